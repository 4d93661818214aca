-- Access-control systems (SKUD): entrances of a library (acs_entrances), their zones (acs_zones, each
-- with a direction), stationary RFID readers (acs_readers) and the readers' antennas
-- (acs_reader_antennas: a reader port in a zone). Passes (acs_events_histories) are written by the
-- hardware with the reader and its port; the antenna of that reader and port gives the zone, the
-- zone its direction. Periods are whole days: p_date_start and p_date_end are inclusive, null is open.

-- The direction types the code names: 1 entry, 2 exit.
INSERT INTO public.acs_direction_types (id, name) VALUES (1, 'Вход'), (2, 'Выход');

CREATE OR REPLACE FUNCTION public.web_acs_direction_types_get()
RETURNS TABLE (id integer, name text)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name FROM public.acs_direction_types t ORDER BY t.id;
$$;

CREATE OR REPLACE FUNCTION public.web_acs_readers_types_get()
RETURNS TABLE (id integer, name text, ports_count integer)
LANGUAGE sql STABLE AS $$
    SELECT t.id, t.name, t.ports_count FROM public.acs_readers_types t ORDER BY t.id;
$$;

-- The owner's entrances (of one library, or all when p_library_id is null), one row per antenna with
-- its zone and reader, plus a row for each zone and each reader without antennas, and for each
-- entrance with neither.
CREATE OR REPLACE FUNCTION public.web_acs_get(p_library_id uuid, p_owner_id uuid)
RETURNS TABLE (entrance_id integer, entrance_name text, library_id uuid, library_name text, zone_id integer,
               zone_name text, direction_type_id integer, direction_type_name text, reader_id integer,
               reader_name text, ip_address text, ip_port integer, reader_type_id integer, reader_type_name text,
               antenna_id integer, antenna_name text, reader_port_number integer)
LANGUAGE sql STABLE AS $$
    SELECT e.id, e.name, l.id, l.name, z.id, z.name, z.direction_type_id, d.name, r.id, r.name, r.ip_address,
           r.port, r.reader_type_id, t.name, a.id, a.name, a.reader_port_number
    FROM public.acs_entrances e
    JOIN public.lib_libraries l ON l.id = e.library_id
    LEFT JOIN ((public.acs_zones z LEFT JOIN public.acs_reader_antennas a ON a.zone_id = z.id)
               FULL JOIN public.acs_readers r ON r.id = a.reader_id) ON e.id = coalesce(z.entrance_id, r.entrance_id)
    LEFT JOIN public.acs_direction_types d ON d.id = z.direction_type_id
    LEFT JOIN public.acs_readers_types t ON t.id = r.reader_type_id
    WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR e.library_id = p_library_id)
    ORDER BY l.name, e.name, e.id, z.id, r.id, a.id;
$$;

-- p_id null adds an entrance, else edits it, in the libraries of owner p_owner_id only; p_entrance_id
-- returns its id (null when none was found).
CREATE OR REPLACE FUNCTION public.web_acs_entrance_modify(p_id integer, p_name text, p_library_id uuid,
                                                          p_owner_id uuid, INOUT p_entrance_id integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_id IS NULL THEN
        INSERT INTO public.acs_entrances (name, library_id)
        SELECT p_name, l.id FROM public.lib_libraries l WHERE l.id = p_library_id AND l.owner_id = p_owner_id
        RETURNING id INTO p_entrance_id;
    ELSE
        UPDATE public.acs_entrances SET name = p_name, library_id = p_library_id
        WHERE id = p_id AND library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id)
          AND p_library_id IN (SELECT l.id FROM public.lib_libraries l WHERE l.owner_id = p_owner_id)
        RETURNING id INTO p_entrance_id;
    END IF;
END
$$;

-- Whether entrance p_entrance_id is in a library of owner p_owner_id.
CREATE OR REPLACE FUNCTION public.acs_entrance_owned(p_entrance_id integer, p_owner_id uuid)
RETURNS boolean
LANGUAGE sql STABLE AS $$
    SELECT EXISTS (SELECT 1 FROM public.acs_entrances e JOIN public.lib_libraries l ON l.id = e.library_id
                   WHERE e.id = p_entrance_id AND l.owner_id = p_owner_id);
$$;

-- p_id null adds a zone, else edits it, at the entrances of owner p_owner_id only; p_zone_id returns
-- its id (null when none was found).
CREATE OR REPLACE FUNCTION public.web_acs_zone_modify(p_id integer, p_name text, p_entrance_id integer,
                                                      p_direction_type_id integer, p_owner_id uuid,
                                                      INOUT p_zone_id integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_id IS NULL THEN
        INSERT INTO public.acs_zones (name, entrance_id, direction_type_id)
        SELECT p_name, p_entrance_id, p_direction_type_id WHERE public.acs_entrance_owned(p_entrance_id, p_owner_id)
        RETURNING id INTO p_zone_id;
    ELSE
        UPDATE public.acs_zones SET name = p_name, entrance_id = p_entrance_id, direction_type_id = p_direction_type_id
        WHERE id = p_id
          AND public.acs_entrance_owned(entrance_id, p_owner_id) AND public.acs_entrance_owned(p_entrance_id, p_owner_id)
        RETURNING id INTO p_zone_id;
    END IF;
END
$$;

-- p_id null adds a reader, else edits it, at the entrances of owner p_owner_id only; p_reader_id
-- returns its id (null when none was found).
CREATE OR REPLACE FUNCTION public.web_acs_reader_modify(p_id integer, p_name text, p_ip_address text,
                                                        p_ip_port integer, p_reader_type_id integer,
                                                        p_entrance_id integer, p_owner_id uuid,
                                                        INOUT p_reader_id integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_id IS NULL THEN
        INSERT INTO public.acs_readers (name, ip_address, port, reader_type_id, entrance_id)
        SELECT p_name, p_ip_address, p_ip_port, p_reader_type_id, p_entrance_id
        WHERE public.acs_entrance_owned(p_entrance_id, p_owner_id)
        RETURNING id INTO p_reader_id;
    ELSE
        UPDATE public.acs_readers
        SET name = p_name, ip_address = p_ip_address, port = p_ip_port, reader_type_id = p_reader_type_id,
            entrance_id = p_entrance_id
        WHERE id = p_id
          AND public.acs_entrance_owned(entrance_id, p_owner_id) AND public.acs_entrance_owned(p_entrance_id, p_owner_id)
        RETURNING id INTO p_reader_id;
    END IF;
END
$$;

-- p_id null adds an antenna, else edits it, on a zone and a reader of owner p_owner_id only;
-- p_antenna_id returns its id (null when none was found).
CREATE OR REPLACE FUNCTION public.web_acs_antenna_modify(p_id integer, p_name text, p_reader_port_number integer,
                                                         p_zone_id integer, p_reader_id integer, p_owner_id uuid,
                                                         INOUT p_antenna_id integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_id IS NULL THEN
        INSERT INTO public.acs_reader_antennas (name, reader_port_number, zone_id, reader_id)
        SELECT p_name, p_reader_port_number, p_zone_id, p_reader_id
        WHERE p_zone_id IN (SELECT z.id FROM public.acs_zones z WHERE public.acs_entrance_owned(z.entrance_id, p_owner_id))
          AND p_reader_id IN (SELECT r.id FROM public.acs_readers r WHERE public.acs_entrance_owned(r.entrance_id, p_owner_id))
        RETURNING id INTO p_antenna_id;
    ELSE
        UPDATE public.acs_reader_antennas
        SET name = p_name, reader_port_number = p_reader_port_number, zone_id = p_zone_id, reader_id = p_reader_id
        WHERE id = p_id
          AND zone_id IN (SELECT z.id FROM public.acs_zones z WHERE public.acs_entrance_owned(z.entrance_id, p_owner_id))
          AND p_zone_id IN (SELECT z.id FROM public.acs_zones z WHERE public.acs_entrance_owned(z.entrance_id, p_owner_id))
          AND p_reader_id IN (SELECT r.id FROM public.acs_readers r WHERE public.acs_entrance_owned(r.entrance_id, p_owner_id))
        RETURNING id INTO p_antenna_id;
    END IF;
END
$$;

-- The visits at the owner's entrances (of one library, or all when p_library_id is null): each entry
-- pass in the period with the same RFID code's next exit pass at that entrance (null while inside)
-- and the whole minutes between them, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_acs_events_get(p_library_id uuid, p_owner_id uuid, p_date_start timestamp,
                                                     p_date_end timestamp, p_sort_id integer, p_sort_direction integer,
                                                     p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, rfid_code text, client_name text, date_in timestamp, date_out timestamp,
               minutes_between integer, entrance_id integer, entrance_name text, library_id uuid,
               library_name text, rows_count integer)
LANGUAGE sql STABLE AS $$
    WITH p AS (SELECT h.id, h.event_date, h.rfid_code, h.client_name, z.direction_type_id, e.id AS entrance_id,
                      e.name AS entrance_name, l.id AS library_id, l.name AS library_name
               FROM public.acs_events_histories h
               JOIN public.acs_reader_antennas a ON a.reader_id = h.reader_id AND a.reader_port_number = h.reader_port_number
               JOIN public.acs_zones z ON z.id = a.zone_id
               JOIN public.acs_entrances e ON e.id = z.entrance_id
               JOIN public.lib_libraries l ON l.id = e.library_id
               WHERE l.owner_id = p_owner_id AND (p_library_id IS NULL OR e.library_id = p_library_id))
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT i.id, i.rfid_code, i.client_name, i.event_date AS date_in, o.event_date AS date_out,
                 floor(extract(epoch FROM o.event_date - i.event_date) / 60)::integer AS minutes_between,
                 i.entrance_id, i.entrance_name, i.library_id, i.library_name
          FROM p i
          LEFT JOIN LATERAL (SELECT x.event_date FROM p x
                             WHERE x.direction_type_id = 2 AND x.entrance_id = i.entrance_id
                               AND x.rfid_code = i.rfid_code AND x.event_date > i.event_date
                             ORDER BY x.event_date LIMIT 1) o ON true
          WHERE i.direction_type_id = 1
            AND (p_date_start IS NULL OR i.event_date::date >= p_date_start::date)
            AND (p_date_end IS NULL OR i.event_date::date <= p_date_end::date)) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.rfid_code)
                  WHEN 3 THEN rank() OVER (ORDER BY r.client_name)
                  WHEN 4 THEN rank() OVER (ORDER BY r.date_in)
                  WHEN 5 THEN rank() OVER (ORDER BY r.date_out)
                  WHEN 6 THEN rank() OVER (ORDER BY r.minutes_between)
                  WHEN 7 THEN rank() OVER (ORDER BY r.entrance_id)
                  WHEN 8 THEN rank() OVER (ORDER BY r.entrance_name)
                  WHEN 9 THEN rank() OVER (ORDER BY r.library_id)
                  WHEN 10 THEN rank() OVER (ORDER BY r.library_name)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;

-- The passes at one part of the owner's systems: p_level 1 an entrance, 2 a zone, 3 an antenna (its
-- id p_level_id), each with its zone, direction and antenna, sorted by result column and paged.
CREATE OR REPLACE FUNCTION public.web_acs_advanced_events_get(p_level integer, p_level_id integer, p_owner_id uuid,
                                                              p_date_start timestamp, p_date_end timestamp,
                                                              p_sort_id integer, p_sort_direction integer,
                                                              p_rows_on_page integer, p_rows_offset integer)
RETURNS TABLE (id integer, event_date timestamp, rfid_code text, client_name text, reader_id integer,
               direction_type_id integer, direction_type_name text, zone_id integer, zone_name text,
               antenna_id integer, antenna_name text, rows_count integer)
LANGUAGE sql STABLE AS $$
    SELECT r.*, (count(*) OVER ())::integer
    FROM (SELECT h.id, h.event_date, h.rfid_code, h.client_name, h.reader_id, z.direction_type_id,
                 d.name AS direction_type_name, z.id AS zone_id, z.name AS zone_name, a.id AS antenna_id,
                 a.name AS antenna_name
          FROM public.acs_events_histories h
          JOIN public.acs_readers rd ON rd.id = h.reader_id
          JOIN public.acs_entrances e ON e.id = rd.entrance_id
          JOIN public.lib_libraries l ON l.id = e.library_id
          LEFT JOIN public.acs_reader_antennas a ON a.reader_id = h.reader_id AND a.reader_port_number = h.reader_port_number
          LEFT JOIN public.acs_zones z ON z.id = a.zone_id
          LEFT JOIN public.acs_direction_types d ON d.id = z.direction_type_id
          WHERE l.owner_id = p_owner_id
            AND CASE p_level WHEN 1 THEN e.id = p_level_id WHEN 2 THEN z.id = p_level_id
                             WHEN 3 THEN a.id = p_level_id ELSE false END
            AND (p_date_start IS NULL OR h.event_date::date >= p_date_start::date)
            AND (p_date_end IS NULL OR h.event_date::date <= p_date_end::date)) r
    ORDER BY (CASE coalesce(p_sort_id, 1)
                  WHEN 2 THEN rank() OVER (ORDER BY r.event_date)
                  WHEN 3 THEN rank() OVER (ORDER BY r.rfid_code)
                  WHEN 4 THEN rank() OVER (ORDER BY r.client_name)
                  WHEN 5 THEN rank() OVER (ORDER BY r.reader_id)
                  WHEN 6 THEN rank() OVER (ORDER BY r.direction_type_id)
                  WHEN 7 THEN rank() OVER (ORDER BY r.direction_type_name)
                  WHEN 8 THEN rank() OVER (ORDER BY r.zone_id)
                  WHEN 9 THEN rank() OVER (ORDER BY r.zone_name)
                  WHEN 10 THEN rank() OVER (ORDER BY r.antenna_id)
                  WHEN 11 THEN rank() OVER (ORDER BY r.antenna_name)
                  ELSE rank() OVER (ORDER BY r.id) END) * CASE WHEN p_sort_direction = 1 THEN -1 ELSE 1 END,
             r.id
    LIMIT p_rows_on_page OFFSET p_rows_offset;
$$;
