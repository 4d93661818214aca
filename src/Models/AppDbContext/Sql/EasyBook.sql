-- Desktop RFID readers (mon_devices, named by their id), as their own software calls the service:
-- licence, library, patrons of the device's owner, hourly health (mon_device_data) and read books
-- (bk_books_caches of the device's library). A device id given as text is the uuid's text.

-- One row: true only for a known device whose installation (internals) is paid or in a demo mode.
CREATE OR REPLACE FUNCTION public.easybookdll_device_is_license_valid(p_device_id text)
RETURNS TABLE (is_license_valid boolean)
LANGUAGE sql STABLE AS $$
    SELECT EXISTS (SELECT 1
                   FROM public.mon_devices d
                   JOIN public.lib_libraries l ON l.id = d.library_id
                   JOIN public.owners o ON o.id = l.owner_id
                   JOIN public.internals i ON i.id = o.internal_id
                   WHERE d.id::text = lower(p_device_id)
                     AND (i.payment_date IS NOT NULL OR i.payment_demo_mode IS NOT NULL));
$$;

CREATE OR REPLACE FUNCTION public.easybookdll_library_info_get(p_device_id text)
RETURNS TABLE (library_id uuid, name text)
LANGUAGE sql STABLE AS $$
    SELECT l.id, l.name
    FROM public.mon_devices d
    JOIN public.lib_libraries l ON l.id = d.library_id
    WHERE d.id::text = lower(p_device_id);
$$;

-- A health row of the device for the current date and hour, and the device's last update.
CREATE OR REPLACE FUNCTION public.easybookdll_device_data_add(p_soft_online_count integer, p_device_ok_count integer,
                                                              p_device_error_count integer, p_device_id text,
                                                              p_ip_address text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.mon_device_data (date_value, hour_value, device_id, soft_online_count, device_ok_count,
                                        device_error_count, ip_address)
    SELECT current_date, extract(hour FROM now())::integer, d.id, p_soft_online_count, p_device_ok_count,
           p_device_error_count, p_ip_address
    FROM public.mon_devices d
    WHERE d.id::text = lower(p_device_id);
    UPDATE public.mon_devices SET last_update = now() WHERE id::text = lower(p_device_id);
$$;

-- The patron of the device's owner with id p_id, or, when p_id is null or 0, with card p_rfid_code.
CREATE OR REPLACE FUNCTION public.easybookdll_reader_info_get(p_id integer, p_rfid_code text, p_device_id uuid)
RETURNS TABLE (id integer, name text, abis_code text, rfid_code text, serial_number text, email text)
LANGUAGE sql STABLE AS $$
    SELECT r.id, r.name, r.abis_code, r.rfid_code, r.serial_number, r.email
    FROM public.rdr_readers r
    JOIN public.lib_libraries l ON l.owner_id = r.owner_id
    JOIN public.mon_devices d ON d.library_id = l.id
    WHERE d.id = p_device_id
      AND CASE WHEN coalesce(p_id, 0) <> 0 THEN r.id = p_id ELSE r.rfid_code = p_rfid_code END;
$$;

-- The writes of web_lib_reader_modify (1 adds, 2 edits patron p_reader_id) for the device's owner;
-- p_patron_id returns the patron's id, null when nothing was written (or the device is unknown).
CREATE OR REPLACE FUNCTION public.easybookdll_reader_modify(p_op_id integer, p_reader_id integer, p_name text,
                                                            p_abis_code text, p_rfid_code text,
                                                            p_serial_number text, p_email text, p_device_id uuid,
                                                            INOUT p_patron_id integer)
LANGUAGE plpgsql AS $$
DECLARE
    v_owner_id uuid;
BEGIN
    p_patron_id := NULL;
    SELECT l.owner_id INTO v_owner_id
    FROM public.mon_devices d JOIN public.lib_libraries l ON l.id = d.library_id
    WHERE d.id = p_device_id;
    IF v_owner_id IS NULL
       OR public.web_lib_reader_modify(p_op_id, p_reader_id, p_name, p_abis_code, p_rfid_code, p_serial_number,
                                       p_email, NULL, v_owner_id) = 0 THEN
        RETURN;
    END IF;
    p_patron_id := CASE WHEN p_op_id = 1 THEN currval(pg_get_serial_sequence('public.rdr_readers', 'id'))::integer
                        ELSE p_reader_id END;
END
$$;

-- A book code read in a library (by a desktop reader or a station): new in its cache unchecked,
-- else its last update now.
CREATE OR REPLACE FUNCTION public.bk_books_cache_add_update(p_library_id uuid, p_book_code text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.bk_books_caches (book_code, library_id, date_created, date_last_update, is_checked)
    VALUES (p_book_code, p_library_id, now(), now(), false)
    ON CONFLICT (book_code, library_id) DO UPDATE SET date_last_update = now();
$$;

CREATE OR REPLACE FUNCTION public.easybookdll_books_cache_add_update(p_device_id uuid, p_rfid_code text)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.bk_books_cache_add_update(d.library_id, p_rfid_code) FROM public.mon_devices d WHERE d.id = p_device_id;
$$;
