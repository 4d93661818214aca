-- Desktop RFID readers: workplaces (mon_devices, with the readers' own cfg/cfg2 hex config strings),
-- their types (mon_device_types, each with a configuration type of mon_device_cfg_types) and the
-- hourly data the readers send (mon_device_data: per device, day and hour).

-- The device types, each with its configuration type.
CREATE OR REPLACE FUNCTION public.web_desktop_devices_types_get()
RETURNS TABLE (id integer, name text, type_cfgid integer, type_cfg_name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name, t.device_cfg_type_id, c.name
    FROM public.mon_device_types t
    LEFT JOIN public.mon_device_cfg_types c ON c.id = t.device_cfg_type_id
    ORDER BY t.id;
$$;

-- The owner's workplaces; is_online is 1 when the device sent data for this hour or the one before.
CREATE OR REPLACE FUNCTION public.web_desktop_devices_get(p_library_id uuid, p_owner_id uuid)
RETURNS TABLE (id uuid, name text, is_online integer, type_cfgid integer, type_cfg_name text, type_id integer,
               type_name text, cfg text, cfg2 text, library_id uuid)
LANGUAGE sql STABLE AS $$
    SELECT d.id, d.name,
           (EXISTS (SELECT 1 FROM public.mon_device_data x
                    WHERE x.device_id = d.id AND x.date_value::date + make_interval(hours => x.hour_value)
                                                 >= date_trunc('hour', localtimestamp) - interval '1 hour'))::integer,
           t.device_cfg_type_id, c.name, d.type_id, t.name, d.cfg, d.cfg2, d.library_id
    FROM public.mon_devices d
    JOIN public.lib_libraries l ON l.id = d.library_id
    LEFT JOIN public.mon_device_types t ON t.id = d.type_id
    LEFT JOIN public.mon_device_cfg_types c ON c.id = t.device_cfg_type_id
    WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR d.library_id = p_library_id)
    ORDER BY d.name, d.id;
$$;

-- p_operation 1 adds a workplace, 2 edits and 0 deletes (with its data) the workplace p_id, in the
-- libraries of owner p_owner_id only; p_device_id returns the row's id, null when none was written.
CREATE OR REPLACE FUNCTION public.web_desktop_device_modify(p_operation integer, p_id uuid, p_name text,
                                                            p_type_id integer, p_cfg text, p_cfg2 text,
                                                            p_library_id uuid, p_owner_id uuid,
                                                            INOUT p_device_id uuid)
LANGUAGE plpgsql AS $$
BEGIN
    p_device_id := NULL;
    IF p_operation = 1 THEN
        INSERT INTO public.mon_devices (id, date_created, name, type_id, cfg, cfg2, library_id)
        SELECT gen_random_uuid(), localtimestamp, p_name, p_type_id, p_cfg, p_cfg2, l.id
        FROM public.lib_libraries l WHERE l.id = p_library_id AND l.owner_id = p_owner_id
        RETURNING id INTO p_device_id;
    ELSIF p_operation = 2 THEN
        UPDATE public.mon_devices
        SET name = p_name, type_id = p_type_id, cfg = p_cfg, cfg2 = p_cfg2, library_id = p_library_id
        WHERE id = p_id AND library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id)
          AND p_library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id)
        RETURNING id INTO p_device_id;
    ELSIF p_operation = 0 THEN
        DELETE FROM public.mon_devices
        WHERE id = p_id AND library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id)
        RETURNING id INTO p_device_id;
    END IF;
END
$$;

-- The hourly data of the owner's readers, one row per device and hour with the hour's time as the
-- device's (it was ok) and the software's (it was online) activity, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_desktop_devices_history_get(p_library_id uuid, p_owner_id uuid,
                                                                  p_sort_id integer, p_sort_direction integer,
                                                                  p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (device_id uuid, device_name text, library_name text, last_device_activity timestamp,
               last_software_activity timestamp, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.device_id, r.device_name, r.library_name, r.last_device_activity, r.last_software_activity,
           (count(*) OVER ())::integer
    FROM (SELECT x.id, x.device_id, d.name AS device_name, l.name AS library_name, h.at,
                 CASE WHEN x.device_ok_count > 0 THEN h.at END AS last_device_activity,
                 CASE WHEN x.soft_online_count > 0 THEN h.at END AS last_software_activity
          FROM public.mon_device_data x
          JOIN public.mon_devices d ON d.id = x.device_id
          JOIN public.lib_libraries l ON l.id = d.library_id
          CROSS JOIN LATERAL (SELECT x.date_value::date + make_interval(hours => x.hour_value) AS at) h
          WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR d.library_id = p_library_id)) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.device_name)
                  WHEN 3 THEN rank() OVER (ORDER BY r.library_name)
                  WHEN 4 THEN rank() OVER (ORDER BY r.last_device_activity)
                  WHEN 5 THEN rank() OVER (ORDER BY r.last_software_activity)
                  ELSE rank() OVER (ORDER BY r.device_id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.at DESC, r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- The hourly data of the owner's device on the day of p_selected_date (null: every day).
CREATE OR REPLACE FUNCTION public.web_desktop_device_monitoring_get(p_device_id uuid, p_selected_date timestamp,
                                                                    p_owner_id uuid)
RETURNS TABLE (id integer, device_id uuid, date_value timestamp, hour_value integer, soft_online_count integer,
               device_ok_count integer, device_error_count integer, ip_address text)
LANGUAGE sql STABLE AS $$
    SELECT x.id, x.device_id, x.date_value, x.hour_value, x.soft_online_count, x.device_ok_count,
           x.device_error_count, x.ip_address
    FROM public.mon_device_data x
    JOIN public.mon_devices d ON d.id = x.device_id
    JOIN public.lib_libraries l ON l.id = d.library_id
    WHERE x.device_id = p_device_id AND l.owner_id = p_owner_id
      AND (p_selected_date IS NULL OR x.date_value::date = p_selected_date::date)
    ORDER BY x.date_value, x.hour_value, x.id;
$$;

-- The owner's one workplace, as the list shows it.
CREATE OR REPLACE FUNCTION public.web_desktop_device_current_get(p_device_id uuid, p_owner_id uuid)
RETURNS TABLE (id uuid, name text, is_online integer, type_cfgid integer, type_cfg_name text, type_id integer,
               type_name text, cfg text, cfg2 text, library_id uuid)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.web_desktop_devices_get(NULL, p_owner_id) d WHERE d.id = p_device_id;
$$;
