-- Face detection: recorders (fd_devices), their cameras (fd_device_cameras), logs (fd_logs) and the
-- visitor photos the cameras take (fd_visitors_photos with fd_visitors_values and
-- fd_visitors_full_cadres).

-- A visitor photo with its values and full frame. The stations' own API (it_visitor_photo_add)
-- stores its photos through this function too.
CREATE OR REPLACE FUNCTION public.fd_visitor_photo_add(p_camera_id integer, p_reader_id integer, p_age integer,
                                                       p_attraction integer, p_beard integer, p_emotion integer,
                                                       p_eyes integer, p_glasses integer, p_mask integer,
                                                       p_mouth integer, p_similarity integer, p_race integer,
                                                       p_sex integer, p_photo bytea, p_full_cadre bytea)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer;
BEGIN
    INSERT INTO public.fd_visitors_photos (camera_id, reader_id, date_created, photo)
    VALUES (p_camera_id, p_reader_id, now(), p_photo)
    RETURNING id INTO v_id;

    INSERT INTO public.fd_visitors_values (visitor_photo_id, age, attraction, beard, emotion, eyes, glasses, mask,
                                           mouth, similarity, race, sex)
    VALUES (v_id, coalesce(p_age, 0), coalesce(p_attraction, 0), coalesce(p_beard, 0), coalesce(p_emotion, 0),
            coalesce(p_eyes, 0), coalesce(p_glasses, 0), coalesce(p_mask, 0), coalesce(p_mouth, 0),
            coalesce(p_similarity, 0), coalesce(p_race, 0), coalesce(p_sex, 0));

    IF p_full_cadre IS NOT NULL THEN
        INSERT INTO public.fd_visitors_full_cadres (visitor_photo_id, full_cadre) VALUES (v_id, p_full_cadre);
    END IF;
END
$$;

-- Recorders: p_library_id's, all columns.
CREATE OR REPLACE FUNCTION public.fd_devices_get(p_library_id uuid)
RETURNS TABLE (id integer, hardware_id text, date_created timestamp, ip text, port integer, login text,
               password text, date_last_online timestamp, library_id uuid, last_processed_id integer)
LANGUAGE sql STABLE AS $$
    SELECT d.id, d.hardware_id, d.date_created, d.ip, d.port, d.login, d.password, d.date_last_online, d.library_id,
           d.last_processed_id
    FROM public.fd_devices d
    WHERE d.library_id = p_library_id
    ORDER BY d.id;
$$;

-- p_id null adds a recorder, else edits it; p_device_id returns its id.
CREATE OR REPLACE FUNCTION public.fd_device_modify(p_id integer, p_ip text, p_port integer, p_login text,
                                                   p_password text, p_library_id uuid, INOUT p_device_id integer)
LANGUAGE plpgsql AS $$
BEGIN
    IF p_id IS NULL THEN
        INSERT INTO public.fd_devices (date_created, ip, port, login, password, library_id, last_processed_id)
        VALUES (now(), p_ip, coalesce(p_port, 0), p_login, p_password, p_library_id, 0)
        RETURNING id INTO p_device_id;
    ELSE
        UPDATE public.fd_devices
        SET ip = p_ip, port = coalesce(p_port, port), login = p_login, password = p_password, library_id = p_library_id
        WHERE id = p_id
        RETURNING id INTO p_device_id;
    END IF;
END
$$;

CREATE OR REPLACE FUNCTION public.fd_device_online_set(p_device_id integer)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.fd_devices SET date_last_online = now() WHERE id = p_device_id;
$$;

-- The id of the recorder's last event already processed (its next search starts after it).
CREATE OR REPLACE FUNCTION public.fd_device_processed_id_set(p_device_id integer, p_processed_id integer)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.fd_devices SET last_processed_id = coalesce(p_processed_id, 0) WHERE id = p_device_id;
$$;

-- p_id edits that camera (a null value keeps the column); with no p_id a camera is added to recorder
-- p_device_id.
CREATE OR REPLACE FUNCTION public.fd_device_camera_modify(p_id integer, p_name text, p_ip_address text,
                                                          p_brightness integer, p_contrast integer,
                                                          p_sharpness integer, p_device_id integer,
                                                          p_channel_no integer, p_is_active boolean)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    IF p_id IS NULL THEN
        INSERT INTO public.fd_device_cameras (name, device_id, channel_no, is_active, date_created, is_usb, ip,
                                              brightness, contrast, sharpness)
        VALUES (p_name, p_device_id, coalesce(p_channel_no, 0), coalesce(p_is_active, true), now(), false, p_ip_address,
                coalesce(p_brightness, 0), coalesce(p_contrast, 0), coalesce(p_sharpness, 0));
    ELSE
        UPDATE public.fd_device_cameras
        SET name = coalesce(p_name, name), ip = coalesce(p_ip_address, ip),
            brightness = coalesce(p_brightness, brightness), contrast = coalesce(p_contrast, contrast),
            sharpness = coalesce(p_sharpness, sharpness), device_id = coalesce(p_device_id, device_id),
            channel_no = coalesce(p_channel_no, channel_no), is_active = coalesce(p_is_active, is_active)
        WHERE id = p_id;
    END IF;
END
$$;

-- The cameras of recorder p_id.
CREATE OR REPLACE FUNCTION public.fd_device_cameras_by_id_get(p_id integer)
RETURNS TABLE (id integer, name text, ip_address text, brightness integer, contrast integer, sharpness integer,
               device_id integer, channel_no integer, is_active boolean)
LANGUAGE sql STABLE AS $$
    SELECT c.id, c.name, c.ip, c.brightness, c.contrast, c.sharpness, c.device_id, c.channel_no, c.is_active
    FROM public.fd_device_cameras c
    WHERE c.device_id = p_id
    ORDER BY c.id;
$$;

-- The cameras of the library's recorders.
CREATE OR REPLACE FUNCTION public.fd_device_cameras_get(p_library_id uuid)
RETURNS TABLE (id integer, name text, ip_address text, brightness integer, contrast integer, sharpness integer,
               device_id integer, channel_no integer, is_active boolean)
LANGUAGE sql STABLE AS $$
    SELECT c.* FROM public.fd_devices d CROSS JOIN LATERAL public.fd_device_cameras_by_id_get(d.id) c
    WHERE d.library_id = p_library_id
    ORDER BY c.id;
$$;

-- The library's cameras that no station names.
CREATE OR REPLACE FUNCTION public.fd_device_cameras_without_stations_get(p_library_id uuid)
RETURNS TABLE (id integer, name text, ip_address text, brightness integer, contrast integer, sharpness integer,
               device_id integer, channel_no integer, is_active boolean)
LANGUAGE sql STABLE AS $$
    SELECT c.* FROM public.fd_device_cameras_get(p_library_id) c
    WHERE NOT EXISTS (SELECT 1 FROM public.mon_stations s WHERE s.device_camera_id = c.id);
$$;

-- Sets the camera of station p_sn (null takes it off).
CREATE OR REPLACE FUNCTION public.fd_add_camera_to_station(p_sn text, p_camera_id integer)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.mon_stations SET device_camera_id = p_camera_id WHERE sn = p_sn;
$$;

-- The same for a safekeeper.
CREATE OR REPLACE FUNCTION public.fd_station_camera_add_modify(p_sn text, p_camera_id integer)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.fd_add_camera_to_station(p_sn, p_camera_id);
$$;

-- The library's stations with their camera.
CREATE OR REPLACE FUNCTION public.fd_stations_get(p_library_id uuid)
RETURNS TABLE (id uuid, name text, sn text, station_type_id integer, camera_id integer, camera_name text)
LANGUAGE sql STABLE AS $$
    SELECT s.id, s.name, s.sn, s.station_type_id, s.device_camera_id, c.name
    FROM public.mon_stations s
    LEFT JOIN public.fd_device_cameras c ON c.id = s.device_camera_id
    WHERE s.library_id = p_library_id
    ORDER BY s.name, s.id;
$$;

-- The camera of station p_sn with what connecting to it needs: its own address, credentials and image
-- settings, and its recorder's.
CREATE OR REPLACE FUNCTION public.fd_station_camera_full_info_get(p_sn text)
RETURNS TABLE (id integer, name text, channel_no integer, is_active boolean, ip_address text, login text,
               password text, brightness integer, contrast integer, sharpness integer, device_id integer,
               device_ip text, device_port integer, device_login text, device_password text)
LANGUAGE sql STABLE AS $$
    SELECT c.id, c.name, c.channel_no, c.is_active, c.ip, c.login, c.password, c.brightness, c.contrast, c.sharpness,
           d.id, d.ip, d.port, d.login, d.password
    FROM public.mon_stations s
    JOIN public.fd_device_cameras c ON c.id = s.device_camera_id
    JOIN public.fd_devices d ON d.id = c.device_id
    WHERE s.sn = p_sn;
$$;

-- The same for a safekeeper.
CREATE OR REPLACE FUNCTION public.fd_safe_keeper_camera_full_info_get(p_sn text)
RETURNS TABLE (id integer, name text, channel_no integer, is_active boolean, ip_address text, login text,
               password text, brightness integer, contrast integer, sharpness integer, device_id integer,
               device_ip text, device_port integer, device_login text, device_password text)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.fd_station_camera_full_info_get(p_sn);
$$;

-- The camera of station p_sn, in short.
CREATE OR REPLACE FUNCTION public.fd_station_camera_get(p_sn text)
RETURNS TABLE (id integer, name text, channel_no integer, is_active boolean)
LANGUAGE sql STABLE AS $$
    SELECT c.id, c.name, c.channel_no, c.is_active FROM public.fd_station_camera_full_info_get(p_sn) c;
$$;

-- The same for a safekeeper.
CREATE OR REPLACE FUNCTION public.fd_safe_keeper_camera_get(p_sn text)
RETURNS TABLE (id integer, name text, channel_no integer, is_active boolean)
LANGUAGE sql STABLE AS $$
    SELECT * FROM public.fd_station_camera_get(p_sn);
$$;

-- Patron photos (rdr_reader_photos of the patrons, rdr_readers, of the library's owner).

-- A new photo of patron p_reader_id.
CREATE OR REPLACE FUNCTION public.fd_reader_photo_add(p_reader_id integer, p_photo bytea)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.rdr_reader_photos (date_created, reader_id, photo, is_deleted)
    VALUES (now(), p_reader_id, p_photo, false);
$$;

-- Marks the patron's photos deleted.
CREATE OR REPLACE FUNCTION public.fd_reader_photo_delete(p_reader_id integer)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    PERFORM public.web_reader_photo_modify(p_reader_id, NULL);
END
$$;

-- The patron's photos not deleted.
CREATE OR REPLACE FUNCTION public.fd_reader_photo_by_id_get(p_reader_id integer)
RETURNS TABLE (photo bytea)
LANGUAGE sql STABLE AS $$
    SELECT p.photo FROM public.rdr_reader_photos p
    WHERE p.reader_id = p_reader_id AND NOT coalesce(p.is_deleted, false)
    ORDER BY p.id;
$$;

-- The photos not deleted of the library's patrons added after photo p_start_id (all when null).
CREATE OR REPLACE FUNCTION public.fd_reader_photos_get(p_start_id integer, p_library_id uuid)
RETURNS TABLE (id integer, reader_id integer, photo bytea)
LANGUAGE sql STABLE AS $$
    SELECT p.id, p.reader_id, p.photo
    FROM public.rdr_reader_photos p
    JOIN public.rdr_readers r ON r.id = p.reader_id
    JOIN public.lib_libraries l ON l.owner_id = r.owner_id
    WHERE l.id = p_library_id AND p.id > coalesce(p_start_id, 0) AND NOT coalesce(p.is_deleted, false)
    ORDER BY p.id;
$$;

-- The same rows without the photos.
CREATE OR REPLACE FUNCTION public.fd_reader_with_photos_ids_get(p_start_id integer, p_library_id uuid)
RETURNS TABLE (id integer, reader_id integer)
LANGUAGE sql STABLE AS $$
    SELECT p.id, p.reader_id FROM public.fd_reader_photos_get(p_start_id, p_library_id) p;
$$;

-- The library's patrons with a photo marked deleted.
CREATE OR REPLACE FUNCTION public.fd_reader_deleted_photo_ids_get(p_library_id uuid)
RETURNS TABLE (reader_id integer)
LANGUAGE sql STABLE AS $$
    SELECT DISTINCT p.reader_id
    FROM public.rdr_reader_photos p
    JOIN public.rdr_readers r ON r.id = p.reader_id
    JOIN public.lib_libraries l ON l.owner_id = r.owner_id
    WHERE l.id = p_library_id AND coalesce(p.is_deleted, false)
    ORDER BY p.reader_id;
$$;

CREATE OR REPLACE FUNCTION public.fd_log_add(p_device_id integer, p_camera_id integer, p_log_type integer,
                                             p_message text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.fd_logs (device_id, device_camera_id, log_type, date_created, message)
    VALUES (p_device_id, p_camera_id, coalesce(p_log_type, 0), now(), p_message);
$$;

-- The library's service of type p_type_id (mon_service_types) is online now with version p_version; its
-- mon_services row is added when missing. Each service type's *_service_online_set calls it.
CREATE OR REPLACE FUNCTION public.mon_service_online_set(p_library_id uuid, p_type_id integer, p_version text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    UPDATE public.mon_services SET date_last_online = now(), version = p_version
    WHERE library_id = p_library_id AND type_id = p_type_id;
    IF NOT FOUND THEN
        INSERT INTO public.mon_services (type_id, date_last_online, version, library_id)
        VALUES (p_type_id, now(), p_version, p_library_id);
    END IF;
END
$$;

-- The face-detect service is service type 2 (not seeded: added here when missing).
CREATE OR REPLACE FUNCTION public.fd_service_online_set(p_library_id uuid, p_version text)
RETURNS void
LANGUAGE sql AS $$
    INSERT INTO public.mon_service_types (id, name) VALUES (2, 'Face detect') ON CONFLICT (id) DO NOTHING;
    SELECT public.mon_service_online_set(p_library_id, 2, p_version);
$$;
